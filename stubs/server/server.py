# Stand-in replacement of the vendor's "library server", for local runs and tests.
# It serves a small product catalogue, per-account product libraries and the
# product files from stubs/server/data/. Python 3.11 standard library only.
#
# Usage: python3 stubs/server/server.py [port] [accounts-folder]
import json
import os
import re
import sys
import tempfile
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data")
FILES = os.path.join(DATA, "files")

with open(os.path.join(DATA, "catalogue.json"), encoding="utf-8") as f:
    CATALOGUE = json.load(f)
with open(os.path.join(DATA, "sample_library.json"), encoding="utf-8") as f:
    SAMPLE = json.load(f)
PRODUCT_IDS = {p["id"] for p in CATALOGUE}


def node_ids():
    """Stable ids of the level 0..3 nodes of every product (per level, by first appearance)."""
    seen = [{} for _ in range(4)]
    result = {}
    for p in CATALOGUE:
        ids = []
        for k in range(4):
            path = tuple(p["levels"][:k + 1])
            ids.append(seen[k].setdefault(path, len(seen[k]) + 1))
        result[p["id"]] = ids + [p["id"]]
    return result


NODE_IDS = node_ids()


def to_text(value):
    """Answer a value in list text form."""
    if isinstance(value, (list, tuple)):
        return "(" + " ".join(to_text(v) for v in value) + ")"
    if isinstance(value, int):
        return str(value)
    return '"' + str(value).replace("\\", "\\\\").replace('"', '\\"') + '"'


def library_rows(ids):
    """One 25-item row per product of the account, in catalogue order."""
    positions = {}  # (level, parent id) -> node ids in order of first appearance
    rows = []
    for p in CATALOGUE:
        if p["id"] not in ids:
            continue
        row, parent = [], 0
        for k, (name, node) in enumerate(zip(p["levels"], NODE_IDS[p["id"]])):
            siblings = positions.setdefault((k, parent), [])
            if node not in siblings:
                siblings.append(node)
            row += [name.lower().replace(" ", "-"), node, parent, siblings.index(node), name]
            parent = node
        rows.append(row)
    return rows


class Accounts:
    """Product id lists of the accounts, one JSON file per account."""

    def __init__(self, folder):
        self.folder = folder
        self.lock = threading.Lock()

    def path(self, email):
        return os.path.join(self.folder, "account-" + email.encode("utf-8").hex() + ".json")

    def load(self, email):
        try:
            with open(self.path(email), encoding="utf-8") as f:
                return json.load(f)
        except FileNotFoundError:
            return list(SAMPLE)

    def update(self, email, change=None):
        with self.lock:
            ids = self.load(email)
            if change:
                ids = change(ids)
                with open(self.path(email), "w", encoding="utf-8") as f:
                    json.dump(ids, f)
            return library_rows(set(ids))


def parse_ids(text):
    return [int(t) for t in text.split()]  # ValueError on a bad id


def resources(product_id):
    pattern = re.compile(r"[A-Za-z]+" + str(product_id))
    return sorted(n for n in os.listdir(FILES)
                  if pattern.fullmatch(os.path.splitext(n)[0]) and os.path.isfile(os.path.join(FILES, n)))


class Handler(BaseHTTPRequestHandler):
    accounts = None  # set in main()

    def log_message(self, *args):
        pass

    def send(self, body, content_type="text/plain; charset=utf-8", code=200):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path = urlsplit(self.path).path
        if not path.startswith("/files/"):
            return self.send("status=404")
        name = unquote(path[len("/files/"):])
        full = os.path.join(FILES, name)
        if not name or "/" in name or "\\" in name or ".." in name or not os.path.isfile(full):
            return self.send("status=404", code=404)
        with open(full, "rb") as f:
            self.send(f.read(), "application/octet-stream")

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        form = parse_qs(self.rfile.read(length).decode("utf-8", "replace"), keep_blank_values=True)
        field = lambda name: form.get(name, [""])[0]
        path, email = urlsplit(self.path).path, field("email")
        try:
            if path == "/library":
                answer = self.accounts.update(email)
            elif path == "/add":
                new = parse_ids(field("ids"))
                answer = self.accounts.update(email, lambda ids: ids + [
                    i for i in dict.fromkeys(new) if i in PRODUCT_IDS and i not in ids])
            elif path == "/remove":
                gone = set(parse_ids(field("ids")))
                answer = self.accounts.update(email, lambda ids: [i for i in ids if i not in gone])
            elif path == "/resources":
                ids = parse_ids(field("id"))
                if len(ids) != 1:
                    raise ValueError(field("id"))
                answer = resources(ids[0])
            else:
                return self.send("status=404")
        except ValueError:  # a bad id
            return self.send("status=400")
        self.send(to_text(answer))

    def do_other(self):
        self.send("status=404")

    do_PUT = do_DELETE = do_PATCH = do_OPTIONS = do_other


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    folder = sys.argv[2] if len(sys.argv) > 2 else tempfile.mkdtemp(prefix="library-accounts-")
    os.makedirs(folder, exist_ok=True)
    Handler.accounts = Accounts(folder)
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print(f"serving on http://127.0.0.1:{port}/ accounts in {folder}", flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
